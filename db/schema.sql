-- DalnoTra's database for MariaDB: safe to load again (mysql < db/schema.sql).
CREATE DATABASE IF NOT EXISTS dalnotra;
CREATE USER IF NOT EXISTS 'dalnotra'@'localhost' IDENTIFIED BY 'dalnotra';
GRANT ALL PRIVILEGES ON dalnotra.* TO 'dalnotra'@'localhost';
USE dalnotra;

CREATE TABLE IF NOT EXISTS UserTypes (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    UserType VARCHAR(50) NOT NULL,
    ShortName VARCHAR(50),
    FullName VARCHAR(200),
    Description VARCHAR(500),
    IsActive BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS Users (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    UserId VARCHAR(50) NOT NULL UNIQUE,
    FirstName VARCHAR(100) NOT NULL,
    LastName VARCHAR(100),
    Email VARCHAR(200) NOT NULL UNIQUE,
    Password VARCHAR(200) NOT NULL,
    PhoneNumber VARCHAR(50),
    Mobile VARCHAR(50),
    UserTypeId INT NOT NULL REFERENCES UserTypes (Id),
    IsVarified BOOLEAN NOT NULL DEFAULT FALSE,
    Country VARCHAR(100),
    Zip VARCHAR(20),
    State VARCHAR(100),
    City VARCHAR(100),
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    LastModified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    DateOfJoining DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    UserUnder VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS Products (
    ProductId INT AUTO_INCREMENT PRIMARY KEY,
    ProductName VARCHAR(200) NOT NULL,
    ProductDescription VARCHAR(1000),
    CurrentUnit DECIMAL(18, 2) NOT NULL,
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    ModifiedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    IsDeleted BOOLEAN NOT NULL DEFAULT FALSE,
    Remark VARCHAR(500)
);

CREATE TABLE IF NOT EXISTS Sales (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    UserId VARCHAR(50) NOT NULL,
    SalesDate DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS SalesProducts (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    SaleId INT NOT NULL REFERENCES Sales (Id),
    ProductId INT NOT NULL REFERENCES Products (ProductId),
    TotalSaleCount INT NOT NULL,
    CurrentUnit DECIMAL(18, 2) NOT NULL
);

CREATE TABLE IF NOT EXISTS Insentives (
    InsentiveId INT AUTO_INCREMENT PRIMARY KEY,
    AllounceType VARCHAR(200) NOT NULL,
    UserTypeId INT NOT NULL REFERENCES UserTypes (Id),
    CurrentRate DOUBLE NOT NULL,
    Days INT NOT NULL,
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    ModifiedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    Remark VARCHAR(500)
);

CREATE TABLE IF NOT EXISTS Payments (
    id INT AUTO_INCREMENT PRIMARY KEY,
    UserId VARCHAR(50) NOT NULL,
    MinDate DATE NOT NULL,
    MaxDate DATE NOT NULL,
    PaymentDate DATETIME NOT NULL,
    IsPaymentDone BOOLEAN NOT NULL
);

CREATE TABLE IF NOT EXISTS PaymentDetails (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    PaymentId INT NOT NULL REFERENCES Payments (id),
    AllowanceType VARCHAR(200) NOT NULL,
    Rate DECIMAL(18, 2) NOT NULL,
    Allowance DECIMAL(18, 2) NOT NULL
);

-- The admin signs in as ADMIN (or admin@dalnotra.local) with admin123; Password is what Register stores:
-- Base64 of TripleDES_Encryption("admin123", "ADMIN").
INSERT INTO UserTypes (Id, UserType, ShortName, FullName, Description)
VALUES (1, 'Admin', 'ADM', 'Administrator', 'Manages the network') ON DUPLICATE KEY UPDATE Id = Id;
INSERT INTO Users (UserId, FirstName, Email, Password, UserTypeId, IsVarified)
VALUES ('ADMIN', 'Admin', 'admin@dalnotra.local', 'FcxGUQcirSerkX9r4Hoo1dIzolV5sBIr', 1, TRUE) ON DUPLICATE KEY UPDATE UserId = UserId;
